// Stand-in for the game's example ERC1155 contract on the SKALE chain.
// SPDX-License-Identifier: MIT
pragma solidity ^0.8.0;

import "@openzeppelin/contracts/token/ERC1155/ERC1155.sol";

contract ExampleERC1155 is ERC1155 {
    constructor() ERC1155("http://127.0.0.1:8546/{id}.json") {
        _mint(0xe6a733CAb202D70B286e7c16f5bC009B3F63E5Fa, 1, 1, "");
    }
}
